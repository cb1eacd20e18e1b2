/*
 * Builds a sign-up form with email and password fields, a terms checkbox with a EULA link, a
 * privacy policy link, and Sign Up and Verify buttons. Sign Up starts disabled and dimmed, and
 * toggling the checkbox enables it only while the box is checked. On Sign Up, the password must
 * have at least 8 characters and the email must be non-empty; otherwise a modal says which check
 * failed. Valid input shows a busy message and goes to the AuthenticationSelecting, which also
 * receives the Verify request for the verification code screen.
 */
using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using System;
using TexturePackerLoader;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.UI.Screens.User
{
	public class SignUp : AuthenticationScreen
	{
		SecureTextField passwordField;

		TextField emailField;

		CheckBox agreeTermsCheckbox;

		Button signUpButton;

		public SignUp(AuthenticationSelecting authenticationSelecting, Microsoft.Xna.Framework.Point screenSize, UserInterface ui, SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio)
		: base(authenticationSelecting, screenSize, ui, uiTextureAtlas, audio)
		{
			this.AddFields();
		}

		void AddFields()
		{
			// Calculate the position of the form:
			// Email and password fields, agree to terms and conditions checkbox, and sign up button

			var formLeft = Frame.X + Frame.Width / 2 - 172;
			var formTop = Frame.Y + Frame.Height / 2 - 110;
			var stackLayout = new LinearLayout(
				new Rectangle(formLeft, formTop, 344, 220),
				Orientation.Vertical,
				8
			);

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
			emailLabel.SizeToFit();
			emailLabel.CenterYInParent();

			// TextField for password

			var passwordLayout = new FormLayout(formBounds);
			var passwordLabel = new Label(
				"Password: ",
				Layout.InformationFont
			);
			// No submit action is given, so sign-up starts only from its button, unlike the login
			// form.
			passwordField = new SecureTextField(
				fieldBounds,
				null
			);
			passwordLayout.AddChild(passwordLabel);
			passwordLayout.AddChild(passwordField);
			passwordLabel.SizeToFit();
			passwordLabel.CenterYInParent();

			// Add the form

			stackLayout.AddChild(emailLayout);
			stackLayout.AddChild(passwordLayout);

			// Laid out Checkbox with text and EULA link

			var eulaLayout = new LinearLayout(
				formBounds,
				Orientation.Horizontal,
				0
			);

			// The checkbox drives the Sign Up button's state through OnAgreeTermsToggled.
			this.agreeTermsCheckbox = new CheckBox
			{
				Action = this.OnAgreeTermsToggled
			};
			var agreedLabel = new Label(" I have read and agree to the ", Layout.InformationFont);

			// EULA Text
			const string eulaText = "EULA";
			// The link button is as wide as the measured word, so its hit area matches the text;
			// it is 24 high.
			var eulaTextWidth = (int)Layout.InformationFont.MeasureString(eulaText).X;
			var eulaButton = new Button(
				new Rectangle(0, 0, eulaTextWidth, 24),
				_ => ui.OpenUrl(new Uri("http://www.studio.example/eula.html"))
			);
			// Black at one-eighth alpha fills the two middle background states, while the outer
			// two stay transparent.
			var color = new Color(0, 0, 0, 0.125f);
			eulaButton.SetBackground(Color.Transparent, color, color, Color.Transparent);
			eulaButton.SetForeground(eulaText, Layout.InformationFont, Color.MediumBlue);
			// Made focusable so the link can be reached by focus navigation as well as by
			// clicking.
			eulaButton.IsFocusable = true;

			eulaLayout.AddChild(this.agreeTermsCheckbox);
			eulaLayout.AddChild(agreedLabel);
			eulaLayout.AddChild(eulaButton);
			agreedLabel.CenterYInParent();
			eulaButton.CenterYInParent();

			stackLayout.AddChild(eulaLayout);

			// Laid out text and Privacy Policy link

			var privacyPolicyLayout = new LinearLayout(
				formBounds,
				Orientation.Horizontal,
				0
			);

			var privacyLabel = new Label("View Northwind Studio's ", Layout.InformationFont);

			// Privacy Policy Text
			const string privacyPolicyText = "Privacy Policy";
			var privacyPolicyTextWidth = (int)Layout.InformationFont.MeasureString(privacyPolicyText).X;
			var privacyPolicyButton = new Button(
				new Rectangle(0, 0, privacyPolicyTextWidth, 24),
				_ => ui.OpenUrl(new Uri("http://www.studio.example/privacy-policy.html"))
			);
			privacyPolicyButton.SetBackground(Color.Transparent, color, color, Color.Transparent);
			privacyPolicyButton.SetForeground(privacyPolicyText, Layout.InformationFont, Color.MediumBlue);
			privacyPolicyButton.IsFocusable = true;

			privacyPolicyLayout.AddChild(privacyLabel);
			privacyPolicyLayout.AddChild(privacyPolicyButton);
			privacyLabel.CenterYInParent();
			privacyPolicyButton.CenterYInParent();

			stackLayout.AddChild(privacyPolicyLayout);

			// Add sign up and verify buttons

			var buttonBounds = new Rectangle(0, 0, 344, 44);
			signUpButton = CreateButton(
				buttonBounds,
				_ => this.OnSignUpSelected(),
				"Sign Up"
			);
			// Starts disabled and at half alpha until the terms box is checked.
			this.signUpButton.InteractionEnabled = false;
			this.signUpButton.Alpha = 0.5f;

			stackLayout.AddChild(signUpButton);

			var verifyAccountButton = CreateButton(
				buttonBounds,
				_ => this.authenticationSelecting.OnShowEnterVerificationCodeSelected(),
				"Verify"
			);
			stackLayout.AddChild(verifyAccountButton);

			this.AddChild(stackLayout);
		}

		private void OnAgreeTermsToggled(object obj)
		{
			// Enabled state follows the checkbox, and alpha follows the enabled state: checked
			// gives 1, unchecked gives 0.5.
			this.signUpButton.InteractionEnabled = this.agreeTermsCheckbox.IsChecked;
			this.signUpButton.Alpha = this.signUpButton.InteractionEnabled ? 1 : 0.5f;
			// If Sign Up holds focus when the box is toggled, focus moves on, so a now-disabled
			// button is not left focused.
			if (IsFocussed(this.signUpButton))
			{
				AdvanceFocus();
			}
		}

		private void OnSignUpSelected()
		{
			// The password is masked before validation, so it is hidden even when a modal appears.
			this.passwordField.HideText();
			// The password is checked first: a 7-character password with an empty email reports
			// only the password rule.
			if (passwordField.Text.Length < 8) 
			{
				this.ShowModalMessage("Password must be at least 8 characters long.");
			}
			else if (emailField.Text.Length == 0)
			{
				this.ShowModalMessage("Please enter an email address.");
			}
			else
			{
				// The busy overlay is shown before the request, and this screen does not hide it
				// again.
				this.ShowBusy("Signing up...");
				this.authenticationSelecting.OnSignUpSelected(
					email: emailField.Text,
					password: passwordField.Text
				);
			}
		}
	}
}
